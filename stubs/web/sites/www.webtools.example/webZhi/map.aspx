<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>邮编区域</title></head><body>本地测试页：邮编区域</body></html>
