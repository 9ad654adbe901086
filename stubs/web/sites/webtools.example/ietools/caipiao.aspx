<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>彩票查询</title></head><body>本地测试页：彩票查询</body></html>
