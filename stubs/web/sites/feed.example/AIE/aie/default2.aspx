<!-- Stand-in for the web sites the program names; invented test data. -->|
本地测试快讯一：小区更换路灯$http://sc.sina.com.cn/news/a.html?id=4|
本地测试快讯二：学校举办运动会$http://sc.sina.com.cn/news/a.html?id=5|
