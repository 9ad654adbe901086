<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>列车时刻表</title></head><body>本地测试页：列车时刻表</body></html>
